/*
 * A TextView that, after each layout pass, tells an optional listener whether its text is
 * ellipsized or it has no line limit. The listener is set separately and receives a bool on every
 * layout.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Android.Util;
using Android.Widget;

using Java.Lang;


namespace EldeRex.AndroidShared.Controls
{
    public class EllipsizeTextview : TextView
    {
        private IEllipsizeTextviewListener _listener;

        public EllipsizeTextview(Context context) : base(context) { }

        public EllipsizeTextview(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public EllipsizeTextview(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public void SetEllipseListener(IEllipsizeTextviewListener listener)
        {
            _listener = listener;
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            // Nothing is reported when the layout has no lines. The flag is true when MaxLines
            // equals int.MaxValue or when the last line has ellipsized characters. For example,
            // with three lines the check reads the ellipsis count of line index 2.
            int lineCount = Layout.LineCount;
            if (lineCount > 0)
            {
                bool maxLineZero = MaxLines == int.MaxValue;
                bool ellipsisCount = Layout.GetEllipsisCount(lineCount - 1) > 0;

                _listener?.OnEllipse(maxLineZero || ellipsisCount);
            }
        }
    }
}
