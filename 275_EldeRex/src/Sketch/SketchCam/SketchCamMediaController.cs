/*
 * Acts as a MediaController whose Hide does nothing, so calling Hide leaves the controls showing.
 */
using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace EldeRex.Sketch.SketchCam
{
	public class SketchCamMediaController : MediaController
	{
		public SketchCamMediaController(Context context) : base(context)
		{
		}

		public override void Hide()
		{
		}
	}
}
