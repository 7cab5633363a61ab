// A plain stand-in of Google's flexbox layout (Com.Google.Android.Flexbox) for running 275_EldeRex under Mono: the layout
// is a plain ViewGroup and its layout parameters plain margin parameters (275 only tests a view's parameters for them).
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Google.Android.Flexbox
{
    public class FlexboxLayout : ViewGroup
    {
        public FlexboxLayout(Context context) : base(context) { }
        public FlexboxLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}
