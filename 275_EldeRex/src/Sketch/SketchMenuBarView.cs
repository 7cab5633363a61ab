/*
 * Custom view that can be inflated from layout XML through either attribute constructor; both call
 * Initialize, which does no setup.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace EldeRex.Sketch
{
    public class SketchMenuBarView : View
    {
        public SketchMenuBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public SketchMenuBarView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize ()
        {

        }
    }
}
