/*
 * Draws a reticle over the camera view. A vertical line runs from the top edge down to the point
 * (CenterX, CenterY), a dashed ring circles that point, and a small dot marks its centre. All
 * coordinates are pixels of this view.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Support.V4.Content;

namespace EldeRex.Sketch.SketchCam
{
	public class GuideLines : View
    {
		private Color _verticalColor = Color.Rgb(3,124,240);
		private Color _circleColor = Color.White;

        public int CenterX { get; set; }

		public int CenterY { get; set; }

		public GuideLines(Context context) : base(context)
		{
			SetBackgroundColor(new Color(ContextCompat.GetColor(context, Resource.Color.Sketch_GuidelineBackgroundColor)));
		}

		public GuideLines(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			SetBackgroundColor(new Color(ContextCompat.GetColor(context, Resource.Color.Sketch_GuidelineBackgroundColor)));
		}

		public GuideLines(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			Paint paint = new Paint
			{
				Color = _verticalColor,
				StrokeWidth = 8f
			};

			canvas.DrawLine(CenterX, 0, CenterX, CenterY, paint);

			Paint paintCircle = new Paint
			{
				Color = _circleColor,
				StrokeWidth = 8f
			};
			paintCircle.SetStyle(Paint.Style.Stroke);
			// Each dash is 20 pixels drawn then 10 skipped, starting at phase zero.
			float[] intervals = new float[] { 20.0f, 10 };
			paintCircle.SetPathEffect(new DashPathEffect(intervals, 0.0f));
			Path path = new Path();
			// The ring's radius is a fixed 50 pixels whatever the view size.
			path.AddCircle(CenterX, CenterY, 50, Path.Direction.Cw);
			canvas.DrawPath(path, paintCircle);

			Paint paintCenterDot = new Paint
			{
				Color = _verticalColor
			};
			canvas.DrawCircle(CenterX, CenterY, 2, paintCenterDot);

		}
	}
}
