/*
 * A custom Android view that draws nothing beyond the base View: each of the three constructors
 * calls Initialize, which does no work, and OnDraw only defers to the base.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace EldeRex.Sketch.SketchCam
{
	public class SketchCamPreviewPane : View
	{
		public SketchCamPreviewPane(Context context) : base(context)
		{
			Initialize();
		}

		public SketchCamPreviewPane(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public SketchCamPreviewPane(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		private void Initialize()
		{
			
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
		}
	}
}
