/*
 * Draws an icon over a background shape, either a circle or a rounded rectangle, on top of the
 * layout's child views; when selected, it switches to a check icon over an outlined background.
 * Initialize sets up the default paints, colors and a centered child icon view, whose laid-out
 * bounds position the drawn icon. SetImageUrl adds or removes a second ImageView loaded through
 * Glide. While an image is shown and the view is unselected, the background and icon shrink to a
 * badge in the bottom-right corner. SetSelected and the drawing code share _isSelected and
 * _imageURL, and each draw recomputes its geometry from the canvas clip bounds.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace EldeRex.Items
{
    public class ItemListIconView : RelativeLayout
    {
        public enum BackgroundShape
        {
            Circle,
            RoundedRectangle
        }

        /// <summary>
        /// The centered shape's radius as a fraction of the view width; a view 100 px wide gets a
        /// radius of 40.
        /// </summary>
        private const float DefaultRadiusFactor = 0.4f;
        /// <summary>
        /// The corner badge's radius as a fraction of the width when an image is shown; a view 100
        /// px wide gets a radius of 20.
        /// </summary>
        private const float ContentsRadiusFactor = 0.2f;
        public const float DefaultStrokeWidth = 4f;

        private bool _isSelected;
        private string _imageURL;
        private ImageView _iconView;
        private ImageView _imageView;

        public int IconDrawableID { get; set; }
        public Paint BackgroundPaint { get; set; }
        public Paint BackgroundSelectedPaint { get; set; }
        public int IconColor { get; set; }
        public int IconSelectedColor { get; set; }
        public BackgroundShape IconBackgroundShape { get; set; }
        /// <summary>
        /// Reused on every draw so that no new Rect is allocated per frame.
        /// </summary>
        private Rect _clipRect = new Rect();

        public ItemListIconView(Context context) : base(context)
        {
            Initialize();
        }

        public ItemListIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ItemListIconView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Drawing after base.DispatchDraw places the shape and icon above the child image views.
        /// </summary>
        protected override void DispatchDraw(Canvas canvas)
        {
            base.DispatchDraw(canvas);
            DrawIconWithBackground(canvas);
        }

        /// <summary>
        /// A null or empty URL removes the image view. Otherwise the image view is created once,
        /// centered with the same layout parameters as the icon view, and Glide loads the URL into
        /// it with full disk caching.
        /// </summary>
        public void SetImageUrl(string imageUrl)
        {
            _imageURL = imageUrl;
            if( String.IsNullOrEmpty( _imageURL ) )
            {
                if( _imageView != null )
                {
                    RemoveView(_imageView);
                    _imageView = null;
                }
            }
            else
            {
                if( _imageView == null )
                {
                    _imageView = new ImageView(Context)
                    {
                        LayoutParameters = _iconView.LayoutParameters
                    };

                    _imageView.SetScaleType(ImageView.ScaleType.CenterInside);
                    AddView(_imageView);
                }

                var requestOptions = new Com.Bumptech.Glide.Request.RequestOptions()
                    .InvokeDiskCacheStrategy(Com.Bumptech.Glide.Load.Engine.DiskCacheStrategy.All);
                Com.Bumptech.Glide.Glide.With(Context).Load(_imageURL).Apply(requestOptions).Into(_imageView);
            }
        }

        /// <summary>
        /// Hides the loaded image while selected, so the centered check and its background are
        /// visible, then requests a redraw.
        /// </summary>
        public void SetSelected( bool isSelected )
        {
            _isSelected = isSelected;

            if( _imageView != null )
            {
                _imageView.Visibility = _isSelected ? ViewStates.Gone : ViewStates.Visible;
            }

            Invalidate();
        }

        /// <summary>
        /// Both paints start with the same color, but the selected paint only strokes, so selection
        /// shows as an outline of DefaultStrokeWidth.
        /// </summary>
        private void Initialize()
        {
            Color baseColor = Color.Magenta;

            BackgroundPaint = new Paint( PaintFlags.AntiAlias )
            {
                AntiAlias = true,
                Color = baseColor
            };

            BackgroundPaint.SetStyle( Paint.Style.FillAndStroke );

            BackgroundSelectedPaint = new Paint( PaintFlags.AntiAlias )
            {
                AntiAlias = true,
                Color = baseColor
            };

            BackgroundSelectedPaint.SetStyle( Paint.Style.Stroke );
            BackgroundSelectedPaint.StrokeWidth = DefaultStrokeWidth;
            IconColor = ContextCompat.GetColor(Context, Resource.Color.consoleForegroundColor);
            IconSelectedColor = (int)baseColor;
            _iconView = new ImageView(Context);
            LayoutParams iconLayout = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            iconLayout.AddRule( LayoutRules.CenterInParent, -1 );
            _iconView.LayoutParameters = iconLayout;
            // Mutate keeps this drawable's state from being shared with other uses of the same
            // resource.
            _iconView.SetImageDrawable( ContextCompat.GetDrawable( Context, Resource.Drawable.ic_circle ) .Mutate( ) );
            AddView( _iconView );
            SetBackgroundColor( Color.Transparent );
        }

        /// <summary>
        /// When selected, the check icon, outline paint and selected color are chosen; otherwise
        /// the configured icon, fill paint and icon color are used.
        /// </summary>
        private void DrawIconWithBackground(Canvas canvas)
        {
            canvas.GetClipBounds(_clipRect);
            float originX;
            float originY;
            float maxRadius;
            
            var iconResource = _isSelected ? Resource.Drawable.ic_check_30dp : IconDrawableID;
            var backgroundPaint = _isSelected ? BackgroundSelectedPaint : BackgroundPaint;
            var iconColor = _isSelected ? IconSelectedColor : IconColor;
            
            int left;
            int top;
            int right;
            int bottom;

            // In the badge case, the origin starts at the bottom-right corner and is pulled back
            // by the radius on each axis. Example: a 100 by 100 clip gives a radius of 20 and a
            // diff of 20 on both axes, so the center is (80, 80) and the icon bounds run from 60
            // to 100, touching the right and bottom edges.
            if( !String.IsNullOrEmpty( _imageURL ) && !_isSelected )
            {
                originX = _clipRect.Width( );
                originY = _clipRect.Height( );
                maxRadius = _clipRect.Width() * ContentsRadiusFactor;

                var diff = originX + maxRadius - _clipRect.Width();
                if( diff > 0f )
                {
                    originX -= diff;
                }

                diff = originY + maxRadius - _clipRect.Height();
                if (diff > 0f)
                {
                    originY -= diff;
                }

                var radius2 = maxRadius + maxRadius;
                left = (int)(originX - maxRadius);
                top = (int)(originY - maxRadius);

                right = (int)(left + radius2);
                bottom = (int)(top + radius2);
            }
            else
            {
                // In the centered case, the shape is drawn at the clip center, and the icon sits
                // exactly over the child icon view's laid-out bounds.
                originX = _clipRect.Width( ) * 0.5f;
                originY = _clipRect.Height( ) * 0.5f;
                maxRadius = _clipRect.Width( ) * DefaultRadiusFactor;

                left = _iconView.Left;
                top = _iconView.Top;
                right = _iconView.Right;
                bottom = _iconView.Bottom;
            }

            switch( IconBackgroundShape )
            {
                case BackgroundShape.RoundedRectangle:
                    // The rounded rectangle uses the same square that bounds the circle.
                    canvas.DrawRoundRect( originX - maxRadius, originY - maxRadius, originX + maxRadius, originY + maxRadius, 30f, 30f, backgroundPaint );
                    break;

                default:
                    canvas.DrawCircle( originX, originY, maxRadius, backgroundPaint );
                    break;
            }

            // The drawable is fetched and mutated on every draw, so tinting it does not change
            // other drawables loaded from the same resource.
            Drawable iconDrawable = ContextCompat.GetDrawable(Context, iconResource).Mutate();
            iconDrawable.SetBounds( left, top, right, bottom );
            iconDrawable.SetTint( iconColor );
            iconDrawable.Draw( canvas );
        }
    }
}
