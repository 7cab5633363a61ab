/*
 * Renders an icon glyph from the item-category font as a white, anti-aliased drawable. The glyph
 * string is drawn at a text size equal to the smaller of width and height. It is centered
 * vertically and starts at the left edge. Alpha and the color filter are applied through the
 * shared Paint.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace EldeRex.AndroidShared.Utilities
{
    public class FontIconDrawable : Drawable
    {
        private string _icon;
        private readonly Paint _paint;
        private readonly int _intrinsicWidth;
        private readonly int _intrinsicHeight;

        public FontIconDrawable(Context context, string icon, int width, int height)
        {
            _intrinsicWidth = width;
            _intrinsicHeight = height;
            _icon = icon;
            _paint = new Paint();
            _paint.Color = Color.White;
            _paint.Flags = PaintFlags.AntiAlias;

            FontUtil.SetItemCategoryFont(_paint, context);
        }

        public override void Draw(Canvas canvas)
        {
            var saveCount = canvas.Save();

            canvas.Translate(Bounds.Left, Bounds.Top);

            // A negative intrinsic size falls back to the matching dimension of the bounds.
            var width = IntrinsicWidth < 0 ? Bounds.Width() : IntrinsicWidth;
            var height = IntrinsicHeight < 0 ? Bounds.Height() : IntrinsicHeight;
            var size = System.Math.Min(width, height);

            _paint.TextSize = size;
            // The baseline is shifted so the glyph's middle sits at half the height. With height
            // 48, ascent -40 and descent 10, y = 24 - (-30)/2 = 39.
            canvas.DrawText(_icon, 0, height / 2 - (_paint.Descent() + _paint.Ascent()) / 2, _paint);

            canvas.RestoreToCount(saveCount);
        }

        public override void SetAlpha(int alpha)
        {
            _paint.Alpha = alpha;
        }

        public override void SetColorFilter(ColorFilter cf)
        {
            _paint.SetColorFilter(cf);
        }

        public override int Opacity => _paint.Alpha;
        public override int IntrinsicWidth => _intrinsicWidth;
        public override int IntrinsicHeight => _intrinsicHeight;
    }
}
